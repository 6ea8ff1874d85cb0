-- The factory database renvetoProductCheckDb as the SFactoryDB classes read it: int columns are read with (int),
-- bigint columns with (long). test_status, print_status and dcm default to 0, since rows are written without them and
-- findBySn reads them.
CREATE TABLE renveto_product_SN (
    id bigint PRIMARY KEY,
    count int,
    sn varchar(45),
    serial_no bigint,
    status int,
    deleted int,
    region bigint,
    tenant_id bigint,
    create_time bigint,
    create_people varchar(45),
    modify_time bigint,
    modify_people varchar(45),
    user_id bigint,
    companyNo int,
    batch_id bigint,
    order_id bigint,
    test_status int DEFAULT 0,
    print_status int DEFAULT 0,
    dcm int DEFAULT 0,
    remark varchar(100)
);
CREATE TABLE renveto_order_info (
    id bigint PRIMARY KEY,
    start_sn bigint,
    end_sn bigint,
    status int,
    name varchar(100),
    deleted int,
    region bigint,
    tenant_id bigint,
    create_time bigint,
    create_people varchar(45),
    modify_time bigint,
    modify_people varchar(45),
    user_id varchar(45),
    companyNo int DEFAULT 1
);
CREATE TABLE renveto_product_batch (
    id bigint PRIMARY KEY,
    batchMin bigint,
    batchMax bigint,
    companyNo bigint,
    order_id bigint,
    deleted int,
    region bigint,
    tenant_id bigint,
    create_time bigint,
    create_people varchar(45),
    modify_time bigint,
    modify_people varchar(45),
    name varchar(100),
    user_id varchar(45),
    status int
);
CREATE TABLE renveto_log (
    id integer PRIMARY KEY,
    do_action varchar(100),
    create_time varchar(100),
    modify_time varchar(100),
    action_type int NOT NULL,
    create_people varchar(100),
    modify_people varchar(100)
);
